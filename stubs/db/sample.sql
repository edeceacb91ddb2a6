-- Stand-in sample company: its settings point at the seeded business of the stand-in services
-- (stubs/StandIn/seed.json). Crypted settings are crypted as the service reads them, with the
-- secret given in the session setting stub.secret.
CREATE EXTENSION IF NOT EXISTS pgcrypto;

CREATE FUNCTION pg_temp.crypted(plain text) RETURNS text LANGUAGE sql AS $$
    SELECT replace(encode(iv || encrypt_iv(convert_to(plain, 'UTF8'), digest(current_setting('stub.secret'), 'sha256'), iv, 'aes-cbc'), 'base64'), E'\n', '')
    FROM (SELECT gen_random_bytes(16) AS iv) AS r
$$;

INSERT INTO SETTINGS (ST_KEY, ST_VALUE) VALUES
    ('SysMod.P2', pg_temp.crypted('3f1c2a9e-5b7d-4e1a-9c3b-2d4e6f8a0b1c')),
    ('SysMod.P6', pg_temp.crypted('portal-api')),
    ('SysMod.P7', pg_temp.crypted('supervisor-client')),
    ('SysMod.P10', pg_temp.crypted('rt-demo-initial')),
    ('SysMod.P20', pg_temp.crypted('6a0e9c4f-1d2b-4c3a-8e5f-7b9d0c1e2f3a'));

INSERT INTO PROTECTION (PROT_EMAIL, PROT_ROLESXP, PROT_INVITATIONSXP, PROT_COPILOT, PROT_UPDATEFLAG) VALUES
    ('anne.martin@demo.example', 'Comptable', 3, 1, 0),
    ('bruno.petit@demo.example', 'Assistant', 3, 1, 0),
    ('claire.roux@demo.example', 'Comptable', 3, 1, 1);

INSERT INTO ECDOCDN (DO_PIECE) VALUES ('FA0001'), ('FA0002'), ('FA0003');

INSERT INTO COMPANY (CO_SIREN, CO_SIRET, CO_VATID) VALUES ('123456789', '12345678900012', 'FR32123456789');
